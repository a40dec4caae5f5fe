/*
 * Carries one job's schedule and status as a serializable contract: its due date, repeat interval,
 * completion state, optional requirement flags and string identifiers. Because the class is a data
 * contract, only members tagged as data members are serialized.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class RelatedJobsDetailResponse
    {
        [DataMember]
        public DateTime DueDate { get; set; }
        [DataMember]
        public int Interval { get; set; }
        [DataMember]
        public string IntervalType { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string JobGuidelineText { get; set; }
        [DataMember]
        public bool IsJobCompleted { get; set; }
        /// <summary>
        /// Nullable, so an unset value stays distinct from false; the HSE flag below works the same
        /// way.
        /// </summary>
        [DataMember]
        public bool? ReportFormRequired { get; set; }
        [DataMember]
        public bool? HSEAssessmentRequired { get; set; }
        [DataMember]
        public string PwoId { get; set; }
        [DataMember]
        public string JobType { get; set; }
        [DataMember]
        public string JobDescription { get; set; }
        /// <summary>
        /// Null when no completion date is set, unlike the non-nullable DueDate.
        /// </summary>
        [DataMember]
        public DateTime? LastCompletedDate { get; set; }
        [DataMember]
        public string PstId { get; set; }
        [DataMember]
        public string PwhId { get; set; }
        [DataMember]
        public string WorkOrderStatusId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string DwrId { get; set; }
    }
}
