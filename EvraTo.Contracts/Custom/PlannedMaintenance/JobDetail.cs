/*
 * Summarizes a job with its description, guideline, schedule texts and nullable approval and
 * criticality flags. It also holds a list of MappedComponentDetail entries for the components the
 * job is mapped to.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class JobDetail
    {
        [DataMember]
        public List<MappedComponentDetail> MappedComponentDetail { get; set; }
        [DataMember]
        public bool? IsApproverRequired { get; set; }
        [DataMember]
        public bool? IsHSEAssessmentRequired { get; set; }
        [DataMember]
        public bool? IsJobCritical { get; set; }
        [DataMember]
        public bool? IsOfficeApprovalRequired { get; set; }
        [DataMember]
        public string JobDescription { get; set; }
        [DataMember]
        public string JobGiudelineText { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public string JobSchedule { get; set; }
        [DataMember]
        public string JobScheduleBasedOn { get; set; }
        /// <summary>
        /// Unlike the nullable flags above, the two JSA flags are plain bool, so they cannot carry
        /// an unset state and default to false when absent.
        /// </summary>
        [DataMember]
        public bool IsJsaRequired { get; set; }
        [DataMember]
        public bool IsJsaPermit { get; set; }
    }
}
