/*
 * A name and value pair for one vessel particular, both plain strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class VesselParticularSpecificDetail
    {
        [DataMember]
        public string VesselParticularSpecificName { get; set; }
        [DataMember]
        public string VesselParticularSpecificValue { get; set; }
    }
}
