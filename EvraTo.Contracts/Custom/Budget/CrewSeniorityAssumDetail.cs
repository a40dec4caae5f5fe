/*
 * Carries one seniority cost assumption for a rank and vessel group under a header, with its
 * detail id, a nullable cost and a default flag that reads false when omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class CrewSeniorityAssumDetail
    {
        [DataMember]
        public string HeaderId { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string SeniorityId { get; set; }
        [DataMember]
        public string VesselGroupId { get; set; }
        [DataMember]
        public decimal? SeniorityCost { get; set; }
        [DataMember]
        public string SeniorityDetailId { get; set; }
        [DataMember]
        public bool IsSeniorityDefault { get; set; }
    }
}
