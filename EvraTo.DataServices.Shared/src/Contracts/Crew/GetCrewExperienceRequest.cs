/*
 * Requests experience records for one crew member, narrowed by ExperienceType and a flag that is
 * false when omitted.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Crew;

namespace EvraTo.DataServices.Shared.Contracts.Crew
{
    [DataContract]
    public class GetCrewExperienceRequest
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public ExperienceType ExperienceType { get; set; }
        [DataMember]
        public bool IsOnlyCurrrentExperienceRequired { get; set; }
    }
}
