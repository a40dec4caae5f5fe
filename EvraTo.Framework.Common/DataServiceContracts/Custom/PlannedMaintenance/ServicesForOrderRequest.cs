/*
 * Request contract carrying a component identifier, a service name and a vessel identifier, all
 * strings that are null unless set.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ServicesForOrderRequest
    {
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string ServiceName { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
