/*
 * Request naming a vessel and a department by string id, VesselId and DepId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.WorkAndRest
{
    [DataContract]
    public class GetCrewSignOffDetailRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string DepId { get; set; }
    }
}
