/*
 * Request naming a vessel and a WktId, both as plain serializable strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.WorkAndRest
{
    [DataContract]
    public class GetCrewDetailForCombineRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string WktId { get; set; }
    }
}
