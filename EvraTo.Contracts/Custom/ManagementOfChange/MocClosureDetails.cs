/*
 * Closure data for a record keyed by ModId: remarks, a type Id, lessons learned and a next review
 * date.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.ManagementOfChange
{
    [DataContract]
    public class MocClosureDetails
    {
        [DataMember]
        public string ModId { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public string TypeId { get; set; }
        /// <summary>
        /// Nullable, so a closure without a review date sends null.
        /// </summary>
        [DataMember]
        public DateTime? NextReviewDate { get; set; }
        [DataMember]
        public string LessonsLearned { get; set; }
    }
}
