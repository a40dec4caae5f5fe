/*
 * Carries only the crew id for a crew experiences fetch.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class FetchCrewExperiencesRequest
    {
        [DataMember]
        public string CrewId { get; set; }
    }
}
