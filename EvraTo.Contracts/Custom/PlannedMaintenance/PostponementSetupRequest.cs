/*
 * Serializable request carrying only a vessel id, the same shape as PostponementRequest.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class PostponementSetupRequest
    {
        [DataMember]
        public string VesselId { get; set; }
    }
}
