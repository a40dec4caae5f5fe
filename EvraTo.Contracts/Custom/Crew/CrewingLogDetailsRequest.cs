using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewingLogDetailsRequest
    {
        [DataMember]
        public string DetailsType_FkMatchType { get; set; }
        [DataMember]
        public string Fk_MatchId { get; set; }
    }
}
