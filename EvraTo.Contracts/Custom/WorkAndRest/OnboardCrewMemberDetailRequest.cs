/*
 * Groups the three string keys CrewId, CrewIdTp and VesselId into one serializable request.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.WorkAndRest
{
    [DataContract]
    public class OnboardCrewMemberDetailRequest
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewIdTp { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
