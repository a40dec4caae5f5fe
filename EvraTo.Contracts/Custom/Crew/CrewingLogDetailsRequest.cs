/*
 * Names a log detail type from the shared CrewingLogDetailsType enumeration together with a match
 * id string.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Crew;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewingLogDetailsRequest
    {
        [DataMember]
        public CrewingLogDetailsType DetailsType_FkMatchType { get; set; }
        [DataMember]
        public string Fk_MatchId { get; set; }
    }
}
