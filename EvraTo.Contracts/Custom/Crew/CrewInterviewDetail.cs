/*
 * Data contract for one crew interview record. It says who interviewed and when, gives the outcome
 * both as a numeric code and as a description, and holds the reasons, remarks, and the vessel and
 * rank the interview concerns.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewInterviewDetail
    {
        [DataMember]
        public string CriId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string Interviewer { get; set; }
        [DataMember]
        public DateTime? InterviewDate { get; set; }
        [DataMember]
        public int? InterviewOutcome { get; set; }
        [DataMember]
        public string ReasonsForDecision { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public bool IsCancelled { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string InterviewerPosition { get; set; }
        [DataMember]
        public string Reference { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string OutcomeDescription { get; set; }
        [DataMember]
        public int? CandidateType { get; set; }
        [DataMember]
        public int? RejectReason { get; set; }
        [DataMember]
        public string Comments { get; set; }
    }
}
