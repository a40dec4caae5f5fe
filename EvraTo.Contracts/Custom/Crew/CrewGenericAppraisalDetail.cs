/*
 * Data contract for one appraisal record of a crew member. It carries the record's identifiers and
 * template, the appraiser, company, vessel and rank, ratings and comments as text, and audit
 * fields.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewGenericAppraisalDetail
    {
        [DataMember]
        public string AppId { get; set; }
        [DataMember]
        public string AppType { get; set; }
        [DataMember]
        public string AppraisalPromoteId { get; set; }
        [DataMember]
        public string AppraisalTemplateId { get; set; }
        [DataMember]
        public string AppraiserName { get; set; }
        [DataMember]
        public string Comments { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public bool? IsCancelled { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string Ratings { get; set; }
        [DataMember]
        public DateTime? ReportDate { get; set; }
        [DataMember]
        public string UpdatedByDescription { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}
