/*
 * Asks for a crew member's processed experience, with four boolean switches selecting which
 * experience figures to fetch and rank and vessel ids as context; an omitted switch deserializes
 * as false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.OfficeSafetyAnalysis
{
    [DataContract]
    public class ProcessedExperienceRequest
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public bool FetchCompanyExpr { get; set; }
        [DataMember]
        public bool FetchRankExpr { get; set; }
        [DataMember]
        public bool FetchVesselClientExpr { get; set; }
        [DataMember]
        public bool FetchVesselTypeExpr { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
