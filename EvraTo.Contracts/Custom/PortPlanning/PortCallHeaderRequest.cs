/*
 * Request carrying a PosId and a VesselId, both strings that may arrive null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PortPlanning
{
    [DataContract]
    public class PortCallHeaderRequest
    {
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
