/*
 * Carries header data for a task breakdown: an optional estimated start date, a sequence number
 * kept as text, the task description, and a crew member's name and rank short code and
 * description.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.OfficeManagementOfChange
{
    [DataContract]
    public class OfficeMocTaskBreakDownHeaderDetail
    {
        [DataMember]
        public DateTime? EstimateStartDate { get; set; }
        [DataMember]
        public string SequenceNumber { get; set; }
        [DataMember]
        public string TaskDescription { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewSurname { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
    }
}
