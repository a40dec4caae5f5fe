/*
 * Carries four order and request counters for a dashboard, each a non-nullable int that defaults
 * to 0.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VesselDashboard
{
    [DataContract]
    public class InventoryManager
    {
        [DataMember]
        public int OrderInProcessCount { get; set; }
        [DataMember]
        public int OrderedCount { get; set; }
        [DataMember]
        public int OrderDeliveryOnTheWayCount { get; set; }
        [DataMember]
        public int RequestedInformationCount { get; set; }
    }
}
