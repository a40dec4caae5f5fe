/*
 * Names one e-permit by EphId and the status value MlaIdStatus to set on it, and carries nothing
 * else.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselEPermit
{
    [DataContract]
    public class VesselEPermitStatusUpdateRequest
    {
        [DataMember]
        public string EphId { get; set; }
        [DataMember]
        public string MlaIdStatus { get; set; }
    }
}
