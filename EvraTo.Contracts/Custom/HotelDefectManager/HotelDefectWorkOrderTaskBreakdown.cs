/*
 * Describes one task step of a work order: step and task text, the assigned crew member and rank,
 * an estimated completion time and a deletion flag, keyed by HdtId and linked by HdwId.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HotelDefectManager
{
    [DataContract]
    public class HotelDefectWorkOrderTaskBreakdown
    {
        [DataMember]
        public string ResponsibleRankShortCode { get; set; }
        [DataMember]
        public string HdtId { get; set; }
        [DataMember]
        public string HdwId { get; set; }
        [DataMember]
        public string StepDescription { get; set; }
        [DataMember]
        public string TaskDescription { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public DateTime? EstimatedCompletionDateTime { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        /// <summary>
        /// Crew names appear twice, as CrewFirstName/CrewLastName and as
        /// FirstName/LastName/FullName; each is set on its own, and FullName is not built from the
        /// parts here.
        /// </summary>
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string FullName { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public string LastName { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string Rank { get; set; }
    }
}
