/*
 * Describes one step of a job safety analysis task breakdown: the assigned crew member and rank,
 * the step and task text, its order and planned finish, and the recorded completion. Its JtdId and
 * CompletionRemark line up by name with JSATaskBreakdownCompletionRequest.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.JobSafetyAnalysis
{
    [DataContract]
    public class JSATaskBreakdownDetail
    {
        [DataMember]
        public string CrewForeName { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public DateTime? EstCompletionDateTime { get; set; }
        [DataMember]
        public string StepDescription { get; set; }
        /// <summary>
        /// TaskSequenceNo is nullable, so a step can arrive with no position, and any sort by it
        /// has to place nulls explicitly.
        /// </summary>
        [DataMember]
        public int? TaskSequenceNo { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewIdTp { get; set; }
        /// <summary>
        /// IsDeleted is a plain bool, so a sender that omits it yields false.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string Rank { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string TaskDescription { get; set; }
        [DataMember]
        public DateTime? ActualCompletionDate { get; set; }
        [DataMember]
        public string CompletedBy { get; set; }
        [DataMember]
        public string CompletedById { get; set; }
        [DataMember]
        public string CompletedByRole { get; set; }
        [DataMember]
        public string CompletionRemark { get; set; }
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public string JtdId { get; set; }
    }
}
