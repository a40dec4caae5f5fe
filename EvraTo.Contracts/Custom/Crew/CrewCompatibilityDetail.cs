/*
 * Data contract for one compatibility record. It links CrewId to another party named by
 * CompatibilityWithId and gives that party's rank, PCN and description, plus the type, notes and
 * audit fields.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewCompatibilityDetail
    {
        [DataMember]
        public string CompatibilityId { get; set; }
        [DataMember]
        public string CompatibilityTypeId { get; set; }
        [DataMember]
        public string CompatibilityTypeDesc { get; set; }
        [DataMember]
        public string CompatibilityWithId { get; set; }
        [DataMember]
        public string CompatibilityWithDesc { get; set; }
        [DataMember]
        public DateTime? CreatedOn { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public string CompatibilityNotes { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        /// <summary>
        /// OptimizerResponseBerthId and SitId are optional string links; null simply leaves them
        /// unset.
        /// </summary>
        [DataMember]
        public string OptimizerResponseBerthId { get; set; }
        [DataMember]
        public string SitId { get; set; }
        /// <summary>
        /// IsCancelled is nullable here, so null, false and true are three distinct states.
        /// </summary>
        [DataMember]
        public bool? IsCancelled { get; set; }
        [DataMember]
        public string CompatibilityWithRankId { get; set; }
        [DataMember]
        public string CompatibilityWithRank { get; set; }
        [DataMember]
        public string CompatibilityWithRankDesc { get; set; }
        [DataMember]
        public string CompatibilityWithPCN { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        /// <summary>
        /// IsLinkedRecocord is a plain bool, so it reads false when not sent.
        /// </summary>
        [DataMember]
        public bool IsLinkedRecocord { get; set; }
        /// <summary>
        /// UpdatedOn is a non-nullable DateTime, unlike CreatedOn, so an omitted value becomes
        /// DateTime.MinValue instead of null.
        /// </summary>
        [DataMember]
        public DateTime UpdatedOn { get; set; }
    }
}
