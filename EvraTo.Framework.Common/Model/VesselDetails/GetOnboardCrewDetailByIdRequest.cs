/*
 * Holds a CrewId, a CrewTempId and a VesselId as three strings. The type itself requires none of
 * them to be set.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class GetOnboardCrewDetailByIdRequest
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewTempId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
