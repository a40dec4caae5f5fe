/*
 * Pairs a global value with a vessel-specific value for one attribute keyed by VlkId, with a
 * parameter, a description and an optional bit value.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class VesselAttributeSpecificValue
    {
        [DataMember]
        public string VlkId { get; set; }
        [DataMember]
        public bool? BitValue { get; set; }
        [DataMember]
        public string GlobalValue { get; set; }
        [DataMember]
        public string VlkParam1 { get; set; }
        [DataMember]
        public string VesselSpecificValue { get; set; }
        [DataMember]
        public string Description { get; set; }
    }
}
