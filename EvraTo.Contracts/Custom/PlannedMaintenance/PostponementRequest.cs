/*
 * Serializable request carrying only a vessel id.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class PostponementRequest
    {
        [DataMember]
        public string VesselId { get; set; }
    }
}
