/*
 * Serializable request carrying a single VivId key as it stands.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class PendingOrderDetailRequest
    {
        [DataMember]
        public string VivId { get; set; }
    }
}
