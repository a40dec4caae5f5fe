/*
 * Carries three identifiers, for the component, the parent meter and the vessel, that a caller
 * sends to request attribute details.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ComponentAttributeDetailRequest
    {
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string ParentMeterId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
